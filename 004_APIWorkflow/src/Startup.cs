/*
 * Sets up an ASP.NET Core workflow API in two phases that the host runs in order.
 * ConfigureServices registers MVC with FluentValidation, an EF Core WorkflowContext on SQLite or
 * SQL Server, optional Hangfire, a Quartz hosted service, tenant services, and long lists of
 * validators and app services. Configure then builds the request pipeline. Its per-request
 * middleware copies tenant headers into ConnectionManager members and into the scoped
 * TenantContext before anything else handles the request. The ConnectionData:SyncHRApproval key
 * switches Hangfire on or off in both phases. Configure ends by running tenant migrations
 * synchronously, so startup waits for them to finish.
 */
using System;
using System.IO.Compression;
using System.Linq;
using BLL.Workflow;
using BLL.Workflow.AppServices;
using BLL.Workflow.AppServices.Academic;
using BLL.Workflow.AppServices.AdministrativeRequests;
using BLL.Workflow.AppServices.AttendanceRequests;
using BLL.Workflow.AppServices.BasicData;
using BLL.Workflow.AppServices.ClientRequests;
using BLL.Workflow.AppServices.FinancialRequests;
using BLL.Workflow.AppServices.General;
using BLL.Workflow.AppServices.Helpdesk;
using BLL.Workflow.AppServices.InventoryRequests;
using BLL.Workflow.AppServices.ProcessDALTATO;
using BLL.Workflow.AppServices.PurchasesRequests;
using BLL.Workflow.AppServices.RecruitRequests;
using BLL.Workflow.Helper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.Academic;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow._IAppServices.AttendanceRrequests;
using BLL.Workflow._IAppServices.BasicData;
using BLL.Workflow._IAppServices.ClientRequests;
using BLL.Workflow._IAppServices.FinancialRequests;
using BLL.Workflow._IAppServices.General;
using BLL.Workflow._IAppServices.Helpdesk;
using BLL.Workflow._IAppServices.InventoryRequests;
using BLL.Workflow._IAppServices.ProcessDALTATO;
using BLL.Workflow._IAppServices.PurchasesRequests;
using BLL.Workflow._IAppServices.RecruitRequests;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Repositories;
using FluentValidation;
using FluentValidation.AspNetCore;
using Hangfire;
using Hangfire.SqlServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Primitives;
using Microsoft.OpenApi.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.ClientRequests;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.General;
using Models.Workflow.InventoryRequests.Dto;
using Models.Workflow.PurchasesRequests.Dto;
using Models.Workflow.RecruitRequests.Dto;
using Newtonsoft.Json;
using Quartz;
using Quartz.Impl;
using Quartz.Spi;
using SharedKernel.Global.Middleware;
using DALTATO.Integration;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace API.Workflow
{
    /// <summary>
    /// The host builds this class with its IConfiguration, calls ConfigureServices to fill the
    /// container, and then calls Configure with the built service provider. Anything Configure
    /// resolves must therefore have been registered in ConfigureServices, or GetRequiredService
    /// throws at startup.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// Only registers the compression services and their options. Nothing is compressed until
        /// UseResponseCompression is added to the pipeline in Configure, and only middleware placed
        /// after that call has its responses compressed.
        /// </summary>
        private static void AddBrotliCompression(IServiceCollection services)
        {
            services.AddResponseCompression(options =>
            {
                // ASP.NET Core leaves compression off for HTTPS responses by default. This switch
                // turns it on, so responses sent over TLS are compressed as well.
                options.EnableForHttps = true;
                // Two providers are registered, so a client that accepts either br or gzip gets a
                // compressed response. A client that accepts neither is answered uncompressed.
                options.Providers.Add<BrotliCompressionProvider>();
                options.Providers.Add<GzipCompressionProvider>();
                // Concat extends the framework's default MIME list rather than replacing it, so
                // the types the defaults already cover stay compressible. Any entry here that is
                // already in the defaults just matches again.
                options.MimeTypes = ResponseCompressionDefaults.MimeTypes.Concat(new[]
                    {
                        "application/json", "application/xml", "text/plain"
                    }
                );
            });

            // Both providers use CompressionLevel.Fastest, which trades a larger payload for less
            // CPU per response. Raising the level here changes only the cost per response, not
            // which responses get compressed.
            services.Configure<BrotliCompressionProviderOptions>(options =>
            {
                options.Level = CompressionLevel.Fastest;
            });

            // Gzip gets the same Fastest level as Brotli, so both encodings cost about the same
            // CPU per response whichever one the client negotiates.
            services.Configure<GzipCompressionProviderOptions>(options =>
            {
                options.Level = CompressionLevel.Fastest;
            });
        }

        /// <summary>
        /// Read during ConfigureServices, during Configure, and again on every request inside the
        /// culture and tenant middleware, where dbClientServer is looked up afresh each time.
        /// </summary>
        public IConfiguration Configuration { get; }

        /// <summary>
        /// The host injects the application's built configuration here. The property is get-only,
        /// so this assignment is the only place it is set.
        /// </summary>
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// Registration order mostly does not matter to the container, with one exception: the
        /// ConnectionManager and ConnectionStringData setup must run before AddDbContext, because
        /// the options lambda reads IsSqlite and the connection string computed there.
        /// </summary>
        public void ConfigureServices(IServiceCollection services)
        {
            // The MVC options lambda is empty, so MVC keeps its defaults. With
            // RunDefaultMvcValidationAfterFluentValidationExecutes off, DataAnnotations attributes
            // on a DTO are not evaluated after FluentValidation runs. A DTO without a registered
            // IValidator<T> gets no FluentValidation check at all.
            services.AddMvc(opt =>
                    {
                    }

                )
                // Set the comparability version to 3.0
                .SetCompatibilityVersion(CompatibilityVersion.Version_3_0)
                .AddViewLocalization(LanguageViewLocationExpanderFormat.Suffix)
                .AddFluentValidation(fv =>
                {
                    // Do not run default model state validation after FluentValidation executes
                    fv.RunDefaultMvcValidationAfterFluentValidationExecutes = false;
                    // Make FluentValidation validate child properties
                    fv.ImplicitlyValidateChildProperties = true;
                });



            #region Connection configuration

            // Get the current db server configured in appsettings
            int ClientCode = Configuration.GetValue<int>("ConnectionData:ClientCode");
            // A missing ClientCode key gives 0 from GetValue<int>, and a missing dbClientServer
            // gives null. Both are passed as they are to GetDefaultConnectionString below. The
            // same dbClientServer key is also read per request in Configure's middleware.
            string dbClientServer = Configuration.GetValue<string>("ConnectionData:dbClientServer");

            // ConnectionData:DbProvider = Sqlite selects the SQLite stand-in of SQL Server.
            SharedKernel.Global.ConnectionStringData.DbProvider = Configuration.GetValue<string>("ConnectionData:DbProvider");
            // When SqliteDataPath is absent, the relative folder name "data" is used. DbProvider
            // is stored even when null, and ConnectionStringData.IsSqlite decides the provider in
            // the AddDbContext options below.
            SharedKernel.Global.ConnectionStringData.SqliteDataPath = Configuration.GetValue<string>("ConnectionData:SqliteDataPath") ?? "data";

            // This call comes after DbProvider and SqliteDataPath have been assigned, and before
            // BranchConnectionString is read on the next line. Reordering these steps would hand
            // AddDbContext a value computed from the wrong settings.
            ConnectionManager.GetDefaultConnectionString(ClientCode, dbClientServer);

            // This is captured once, at startup, into a local. The AddDbContext options lambda and
            // the Hangfire storage below both close over this same string. The per-request header
            // values set in Configure are not part of it.
            var defaultConnectionString = ConnectionManager.BranchConnectionString;

            #endregion



            // Database Administration configuration
             services.AddDbContext<WorkflowContext>(
              options => { if (SharedKernel.Global.ConnectionStringData.IsSqlite) options.UseSqlite(defaultConnectionString); else options.UseSqlServer(defaultConnectionString,
                    x => x.MigrationsAssembly("Migrations.Workflow")); },
                    ServiceLifetime.Scoped,
                    ServiceLifetime.Scoped);

            // The same key is read again in Configure into AppConfiguration.SyncHRApproval.
            // Because both reads parse it the same way, the Hangfire services registered here
            // exist exactly when Configure asks for IRecurringJobManager.
            string stringSyncHRApproval = Configuration.GetValue<string>("ConnectionData:SyncHRApproval");
            // A missing or blank value gives false. Otherwise Convert.ToBoolean accepts only
            // "true" or "false" in any letter case after trimming. For example, " True " gives
            // true, while "yes" or "1" throws a FormatException and stops startup.
            bool blSyncHRApproval = !string.IsNullOrWhiteSpace(stringSyncHRApproval) ? System.Convert.ToBoolean(stringSyncHRApproval.Trim()) : false;

            // Hangfire storage and its server are registered only when the flag is true. When it
            // is false, nothing Hangfire-related is in the container, and Configure skips the
            // dashboard and the recurring job.
            if (blSyncHRApproval)
            {
                // Job storage uses the same defaultConnectionString as WorkflowContext, so
                // Hangfire's tables live in that database. PrepareSchemaIfNecessary lets Hangfire
                // create its schema on first start, and EnableHeavyMigrations allows schema
                // upgrades that need heavier changes. A zero QueuePollInterval together with a
                // 5-minute SlidingInvisibilityTimeout means fetched jobs stay invisible to other
                // workers while they are processed. Every 30 minutes, expired job records are
                // checked for removal.
                services.AddHangfire(configuration => configuration
                    .SetDataCompatibilityLevel(CompatibilityLevel.Version_170)
                    .UseSimpleAssemblyNameTypeSerializer()
                    .UseRecommendedSerializerSettings()
                    .UseWorkflowStorage(defaultConnectionString, new SqlServerStorageOptions
                    {
                        CommandBatchMaxTimeout = TimeSpan.FromMinutes(5),
                        SlidingInvisibilityTimeout = TimeSpan.FromMinutes(5),
                        QueuePollInterval = TimeSpan.Zero,
                        UseRecommendedIsolationLevel = true,
                        DisableGlobalLocks = true,
                        EnableHeavyMigrations = true,
                        PrepareSchemaIfNecessary = true,
                        JobExpirationCheckInterval = TimeSpan.FromMinutes(30)
                    }));

                // These options size and pace the Hangfire processing server. Only the timing
                // values without an inline comment are explained below.
                services.AddHangfireServer(options =>
                {
                    // Five workers per logical processor, capped at 20. For example, 2 processors
                    // give 10 workers, 4 give 20, and 16 would give 80 but are capped to 20.
                    options.WorkerCount = Math.Min(Environment.ProcessorCount * 5, 20);
                    options.Queues = new[] { "default", "critical" }; // Define queue priorities
                    options.ServerTimeout = TimeSpan.FromMinutes(5); // Default: 5 minutes
                    options.SchedulePollingInterval = TimeSpan.FromSeconds(15); // Default: 15 seconds
                    options.HeartbeatInterval = TimeSpan.FromSeconds(30); // Default: 30 seconds
                    // ServerCheckInterval is how often this server looks for other servers whose
                    // heartbeat is older than ServerTimeout. Those servers are then treated as
                    // gone.
                    options.ServerCheckInterval = TimeSpan.FromMinutes(1);
                    options.CancellationCheckInterval = TimeSpan.FromSeconds(5); // Default: 5 seconds
                    // On shutdown, running jobs get up to five minutes to stop after cancellation
                    // is signalled before the server gives up waiting.
                    options.ShutdownTimeout = TimeSpan.FromMinutes(5);
                });
            }

            // The Quartz registrations sit outside the SyncHRApproval check, so the Quartz
            // scheduler and its hosted service run whatever that flag says. Transient lifetimes
            // give every resolution a new factory.
            services.AddTransient<IJobFactory, JobFactory>();
            services.AddTransient<ISchedulerFactory, StdSchedulerFactory>();
            // The job class is registered as itself and as transient, so each resolution, such as
            // one per job execution through a DI-based job factory, gets a new instance.
            services.AddTransient<AutoApprovalRequest>();
            // Registered as a hosted service, so the host starts it with the application and stops
            // it on shutdown. No HTTP request is involved, so the header middleware in Configure
            // does not run for it.
            services.AddHostedService<QuartzHostedService>();

            // Scoped: each HTTP request gets one TenantContext, filled by the middleware in
            // Configure from request headers. Any scoped service resolved later in the same
            // request receives that same filled instance.
            services.AddScoped<TenantContext>();
            // Scoped, so Configure has to create its own scope to resolve it at startup rather
            // than taking it from the root provider.
            services.AddScoped<TenantMigrationService>();

            // These three are scoped to the request, so they can depend on the request's
            // TenantContext instance filled by the middleware.
            services.AddScoped(typeof(IConnectionService), typeof(ConnectionServiceAppService));
            services.AddScoped(typeof(IAppConfiguration), typeof(AppConfigService));
            services.AddScoped(typeof(ITenantResolver), typeof(TenantResolver));

            #region Services

            // Caching

            services.AddMemoryCache();


            // With ReferenceLoopHandling.Ignore, Newtonsoft skips a property that would point back
            // to an object already being serialized. Without it, an entity graph with
            // back-references would make serialization throw. AddControllers afterwards adds
            // nothing conflicting, because the MVC registrations are additive.
            services.AddControllersWithViews()
                        .AddNewtonsoftJson(options =>
                            options.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore);

            services.AddControllers();

            // Automapper DTO to Domain
            services.AddAutoMapper(c => c.AddProfile<AutoMapping>(), typeof(Startup));

            // Scoped, so every app service resolved within one request that asks for IUnitOfWork
            // gets the same instance.
            services.AddScoped(typeof(IUnitOfWork), typeof(UnitOfWork));

            // Sync
            services.AddScoped(typeof(IIntegrationManagerForCore), typeof(IntegrationManagerForCore));

            // AppSettings is bound from the same ConnectionData section that the other keys in
            // this class read. Consumers get it through IOptions<AppSettings>, and keys without a
            // matching property are ignored by the binder.
            services.Configure<AppSettings>(Configuration.GetSection("ConnectionData"));


            #region Data Validation for model properties

            // Validators are registered in a separate method so the FluentValidation hook set up
            // on AddMvc above can resolve IValidator<T> for each bound DTO.
            AddValidator(services);

            #endregion

            #region Application services

            // Registers every interface-to-implementation pair the controllers depend on. A
            // controller whose constructor asks for an interface not listed there fails when that
            // controller is activated.
            AddAppServices(services);

            #endregion

            #endregion

            // Register the Swagger generator, defining 1 or more Swagger documents
            services.AddSwaggerGen(c =>
            {
                // The document name "v1" forms part of the JSON path "/swagger/v1/swagger.json"
                // used by SwaggerEndpoint in Configure. Renaming one without the other leaves the
                // UI pointing at a missing document.
                c.SwaggerDoc("v1", new OpenApiInfo { Version = "v1", Title = "Workflow API", Description = "A simple example For Workflow Web API" });
            });

            // Called last, but its position here has no effect on when compression happens. Only
            // the UseResponseCompression call in Configure places it in the pipeline.
            AddBrotliCompression(services);
        }

        /// <summary>
        /// Middleware runs in the order it is added. The header middleware comes first so every
        /// later component sees the culture and tenant values. UseRouting comes before
        /// authentication, authorization and endpoints. The startup migration runs after the
        /// pipeline is built, but before the host starts serving requests.
        /// </summary>
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // The developer exception page and Swagger exist only in the Development environment.
            // Outside it, the JWTMiddleware further down is added instead.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();

                // Enable middleware to serve generated Swagger as a JSON endpoint.
                app.UseSwagger(c =>
                {
                    // Emits the document in Swagger 2.0 format rather than OpenAPI 3, so tools
                    // reading the JSON must understand the older format.
                    c.SerializeAsV2 = true;
                });


                // Enable middleware to serve swagger-ui (HTML, JS, CSS etc.), specifying the Swagger JSON endpoint.
                app.UseSwaggerUI(c => {
                    // The path must match the "v1" document name registered with SwaggerDoc in
                    // ConfigureServices.
                    c.SwaggerEndpoint("/swagger/v1/swagger.json", "Workflow");
                    // An empty prefix serves the UI at the site root. Because this middleware sits
                    // ahead of routing, in Development it answers "/" before the MapGet("/")
                    // endpoint below is reached.
                    c.RoutePrefix = string.Empty;
                });
            }


            // Get value from configration file
            string syncHRApproval = Configuration.GetValue<string>("ConnectionData:SyncHRApproval");
            // Parsed exactly as in ConfigureServices: blank gives false, and anything other than
            // true or false, after trimming and in any case, throws and stops startup. The static
            // AppConfiguration value then decides the Hangfire block below.
            AppConfiguration.SyncHRApproval = !string.IsNullOrWhiteSpace(syncHRApproval) ? Convert.ToBoolean(syncHRApproval.Trim()) : false;
           
            string strCrystalReportUrl = Configuration.GetValue<string>("ConnectionData:CrystalReportUrl");
            AppConfiguration.CrystalReportUrl = string.IsNullOrEmpty( strCrystalReportUrl) ? string.Empty : strCrystalReportUrl.Trim();
            // Stored exactly as read, so a missing key leaves ErpPhysicalPath null.
            AppConfiguration.ErpPhysicalPath = Configuration.GetValue<string>("ConnectionData:ErpPhysicalPath");

            // The key must be present: EndsWith on a null value throws a NullReferenceException,
            // and startup stops.
            AppConfiguration.SolutionPhysicalPath =  Configuration.GetValue<string>("ConnectionData:SolutionPhysicalPath");
            // Ensures exactly one trailing backslash so paths can be appended directly. For
            // example, "Root\Web" becomes "Root\Web\", while "Root\Web\" is left as it is.
            if (!AppConfiguration.SolutionPhysicalPath.EndsWith("\\"))
            {
                AppConfiguration.SolutionPhysicalPath += "\\";
            }

            // Trim is called without a null check, so a missing ErpPublishURL key throws during
            // startup. A present value is stored without surrounding whitespace.
            AppConfiguration.ErpPublishURL = Configuration.GetValue<string>("ConnectionData:ErpPublishURL").Trim();


            // Set Culture

            app.Use(async (context, next) =>
            {
                // Only the first value of the Culture header is used. A missing or blank header
                // leaves the current culture untouched for the request.
                string culture = string.Empty;

                if (context.Request.Headers.TryGetValue("Culture", out StringValues cultureHeader))
                {
                    culture = cultureHeader.FirstOrDefault();
                }

                if (!string.IsNullOrWhiteSpace(culture))
                {
                    // Any non-blank value other than "ar" in any case selects en-US. For example,
                    // "AR" gives ar-EG, while "fr" or "en" gives en-US.
                    var cultureInfo = new System.Globalization.CultureInfo("en-US");
                    if(culture.ToLower() == "ar")
                    {
                        cultureInfo = new System.Globalization.CultureInfo("ar-EG");
                    }
                    // Assigning CurrentCulture and CurrentUICulture in this async middleware makes
                    // them flow into the awaited next.Invoke. Controllers and views for this
                    // request format and localize with the chosen culture.
                    System.Globalization.CultureInfo.CurrentCulture = cultureInfo;
                    System.Globalization.CultureInfo.CurrentUICulture = cultureInfo;
                }

                // Only the first value of each header is used. A missing header leaves an empty
                // string, which is still written to ConnectionManager, so no value carries over
                // from earlier requests for that member.
                string dbServer = string.Empty;
                if (context.Request.Headers.TryGetValue("dbServer", out StringValues dbServerHeader))
                {
                    dbServer = dbServerHeader.FirstOrDefault();
                }
                // set value for db Server
                ConnectionManager.dbServer = dbServer;

                string dbName = string.Empty;
                if (context.Request.Headers.TryGetValue("dbName", out StringValues dbNameHeader))
                {
                    dbName = dbNameHeader.FirstOrDefault();
                }

                // Convert.ToInt32 gives 0 for a null first value but throws a FormatException for
                // non-numeric text such as "abc". That exception leaves the middleware before
                // next.Invoke, unlike the int.TryParse on the same header further down.
                int ActionBy = 0;
                if (context.Request.Headers.TryGetValue("actionBy", out StringValues actionByHeader))
                {
                    ActionBy = Convert.ToInt32(actionByHeader.FirstOrDefault());
                }
                // ActionBy and the other ConnectionManager values are assigned on the type itself,
                // not on a request scope. TenantContext further down carries the same values per
                // request.
                ConnectionManager.ActionBy = ActionBy;


                // set value for db name
                ConnectionManager.dbName = dbName;

                string logDbName = string.Empty;
                if (context.Request.Headers.TryGetValue("logDbName", out StringValues logDbNameHeader))
                {
                    logDbName = logDbNameHeader.FirstOrDefault();
                }
                // set value for log db name
                ConnectionManager.logDbName = logDbName;

                // Same parsing rule as actionBy: a missing header gives 0, "15" gives 15, and
                // non-numeric text throws before the rest of the pipeline runs.
                int ClientCode = 0;
                if (context.Request.Headers.TryGetValue("ClientCode", out StringValues clientCodeHeader))
                {
                    ClientCode = Convert.ToInt32(clientCodeHeader.FirstOrDefault());
                }
                // set value for client code
                ConnectionManager.ClientCode = ClientCode;

                // Convert.ToBoolean gives false for a null first value, accepts "true" or "false"
                // in any case, and throws for text such as "yes" or "1".
                bool HasWhatsAppService = false;
                if (context.Request.Headers.TryGetValue("HasWhatsAppService", out StringValues HasWhatsAppServiceHeader))
                {
                    HasWhatsAppService = Convert.ToBoolean(HasWhatsAppServiceHeader.FirstOrDefault());
                }
                // set value for whatsapp service
                ConnectionManager.HasWhatsAppService = HasWhatsAppService;

                // A missing BranchId header gives 0, and non-numeric text throws, the same as
                // ClientCode.
                int BranchId = 0;
                if (context.Request.Headers.TryGetValue("BranchId", out StringValues BranchIdHeader))
                {
                    BranchId = Convert.ToInt32(BranchIdHeader.FirstOrDefault());
                }
                ConnectionManager.BranchId = BranchId;

                // Read from configuration on every request. When the key is blank or missing, the
                // dbServer header value from this request is used instead. For example, no key
                // plus header "srv1" gives "srv1".
                string dbClientServer = Configuration.GetValue<string>("ConnectionData:dbClientServer");
                ConnectionManager.dbClientServer = !string.IsNullOrWhiteSpace(dbClientServer) ? dbClientServer :
                    ConnectionManager.dbServer;

                // Set Connection string

                ConnectionManager.SetAppConnectionString();
                ConnectionManager.SetPayrollConnectionString();


                // Resolved from RequestServices, so this is the same scoped TenantContext that any
                // controller or app service in this request is given.
                var tenant = context.RequestServices.GetRequiredService<TenantContext>();
                // The header indexer returns empty StringValues when a header is missing, and
                // FirstOrDefault then gives null. A missing dbServer is therefore null here but an
                // empty string on ConnectionManager.
                tenant.DbServer = context.Request.Headers["dbServer"].FirstOrDefault();
                tenant.DbName = context.Request.Headers["dbName"].FirstOrDefault();
                tenant.LogDbName = context.Request.Headers["logDbName"].FirstOrDefault();
                // The implicit string conversion of StringValues joins repeated headers with
                // commas, so two ClientCode headers "7" and "8" become "7,8". That fails to parse
                // and gives 0 here, while the Convert.ToInt32 above took the first value, 7.
                tenant.ClientCode = int.TryParse(context.Request.Headers["ClientCode"], out var cc) ? cc : 0;
                tenant.BranchId = int.TryParse(context.Request.Headers["BranchId"], out var bid) ? bid : 0;
                tenant.ActionBy = int.TryParse(context.Request.Headers["actionBy"], out var uid) ? uid : 0;
                // countryCode is stored only on TenantContext, with no ConnectionManager
                // counterpart. A missing header becomes null through the implicit string
                // conversion.
                tenant.CountryCode = context.Request.Headers["countryCode"];
                // Only a value that parses as true, such as "True" or "true", gives true. A
                // missing or unparsable value gives false rather than throwing.
                tenant.HasWhatsAppService = bool.TryParse(context.Request.Headers["HasWhatsAppService"], out var h) && h;
                // The same fallback as ConnectionManager.dbClientServer, but it falls back to the
                // header-derived tenant.DbServer, which is null rather than empty when the header
                // is missing.
                tenant.DbClientServer = string.IsNullOrWhiteSpace(dbClientServer)
                            ? tenant.DbServer
                            : dbClientServer;

                // Called only after culture, ConnectionManager and TenantContext are set, so every
                // downstream component sees this request's values. Any exception thrown above
                // skips the call entirely.
                await next.Invoke();
            });


            // Endpoint selection happens here, so the authentication and authorization middleware
            // below can see the chosen endpoint's metadata before UseEndpoints runs it.
            app.UseRouting();

            // Relies on the flag parsed above from the same key that gated AddHangfire in
            // ConfigureServices. Entering this block without those registrations would make
            // GetRequiredService<IRecurringJobManager> throw.
            if(AppConfiguration.SyncHRApproval)
            {
                // The dashboard is mounted at /hangfire, ahead of the HTTPS redirect and response
                // compression, so neither of those wraps the dashboard's responses.
                app.UseHangfireDashboard("/hangfire");
                app.UseHangfireServer();
                // AddOrUpdate keys the job by its id, so each restart updates the existing
                // recurring job instead of adding another. Cron.Hourly() fires at minute 0 of
                // every hour. When the job runs, the scoped IPermissionRequestSignaturesAppService
                // registered in AddAppServices is resolved outside any HTTP request, so the header
                // middleware above does not fill its tenant values.
                app.ApplicationServices.GetRequiredService<IRecurringJobManager>().AddOrUpdate<IPermissionRequestSignaturesAppService>("SendEmailToEmployeeAfterHrApproved", s => s.SendEmailToEmployeeAfterHrApproved(), Cron.Hourly());
            }


            // Placed after the Hangfire block, so the redirect applies to requests that reach this
            // point: controllers, the root endpoint, and, in Development, nothing Swagger already
            // answered.
            app.UseHttpsRedirection();

            // UseAuthentication and UseAuthorization sit between UseRouting and UseEndpoints, so
            // authorization policies on controller endpoints are evaluated for the matched route.
            app.UseAuthentication();
            app.UseAuthorization();

            // JWTMiddleware runs only outside Development. It comes after UseAuthorization and
            // before compression and the endpoints, so every controller request in those
            // environments passes through it.
            if (! env.IsDevelopment())
            {
                app.UseMiddleware<JWTMiddleware>();
            }

            // Only middleware and endpoints added after this line have their responses compressed.
            // The Swagger, Hangfire dashboard and earlier middleware responses are not compressed.
            app.UseResponseCompression();

            app.UseEndpoints(endpoints =>
            {
                // Maps attribute-routed controller actions. Their constructors resolve the scoped
                // services registered in AddAppServices.
                endpoints.MapControllers();
                
            
                // A plain-text response at the root for a quick liveness check. In Development,
                // the Swagger UI at the root answers first.
                endpoints.MapGet("/", async context =>
                {
                    context.Response.StatusCode = 200;
                    await context.Response.WriteAsync("Workflow API is running.");
                });
            });


            // A scope is needed because TenantContext and TenantMigrationService are scoped. The
            // using declaration disposes both when Configure returns, after the migration has
            // finished.
            using var scope = app.ApplicationServices.CreateScope();

            // The header middleware does not run for startup code, so this scope's TenantContext
            // is filled by hand. Only ClientCode and DbClientServer are set from configuration,
            // and the other tenant fields keep their default values.
            var tenant = scope.ServiceProvider.GetRequiredService<TenantContext>();
            tenant.ClientCode = Configuration.GetValue<int>("ConnectionData:ClientCode");
            tenant.DbClientServer = Configuration.GetValue<string>("ConnectionData:dbClientServer");
            var migration = scope.ServiceProvider.GetRequiredService<TenantMigrationService>();
            // GetAwaiter().GetResult() blocks Configure until migration completes and rethrows the
            // original exception, not an AggregateException. A failed migration therefore stops
            // the application from starting.
            migration.MigrateAllAsync().GetAwaiter().GetResult();


        }

        /// <summary>
        /// Each DTO type maps to one validator, and transient lifetime gives a new validator for
        /// every resolution. A new DTO that needs validation must be added here, or
        /// FluentValidation will not check it, because the MVC setup relies only on registered
        /// validators.
        /// </summary>
        private static void AddValidator(IServiceCollection services)
        {
            // If two registrations for the same IValidator<T> were present, resolving a single
            // IValidator<T> would return the last one registered, so each DTO type should appear
            // once.
            services.AddTransient<IValidator<AcademicAgencyNatureDto>, AcademicAgencyNatureValidator>();
            services.AddTransient<IValidator<AcademicAgencyTypeDto>, AcademicAgencyTypeValidator>();
            services.AddTransient<IValidator<AcademicAwardTypeDto>, AcademicAwardTypeValidator>();
            services.AddTransient<IValidator<AcademicBeneficiaryTypeDto>, AcademicBeneficiaryTypeValidator>();
            services.AddTransient<IValidator<AcademicCoExtraCurricularLocationDto>, AcademicCoExtraCurricularLocationValidator>();
            services.AddTransient<IValidator<AcademicCommitteeAuthorizationDto>, AcademicCommitteeAuthorizationValidator>();
            services.AddTransient<IValidator<AcademicCommitteeCategoryDto>, AcademicCommitteeCategoryValidator>();
            services.AddTransient<IValidator<AcademicCommitteeLevelDto>, AcademicCommitteeLevelValidator>();
            services.AddTransient<IValidator<AcademicCommitteeRoleDto>, AcademicCommitteeRoleValidator>();
            services.AddTransient<IValidator<AcademicCommitteeTypeDto>, AcademicCommitteeTypeValidator>();
            services.AddTransient<IValidator<AcademicCourseLevelDto>, AcademicCourseLevelValidator>();
            services.AddTransient<IValidator<AcademicCurricularActivityCategoryDto>, AcademicCurricularActivityCategoryValidator>();
            services.AddTransient<IValidator<AcademicCurricularActivityTypeDto>, AcademicCurricularActivityTypeValidator>();
            services.AddTransient<IValidator<AcademicFundStatusDto>, AcademicFundStatusValidator>();
            services.AddTransient<IValidator<AcademicInstituteDto>, AcademicInstituteValidator>();
            services.AddTransient<IValidator<AcademicLogisticDto>, AcademicLogisticValidator>();
            services.AddTransient<IValidator<AcademicNURoleDto>, AcademicNURoleValidator>();
            services.AddTransient<IValidator<AcademicOnCampusLocationDto>, AcademicOnCampusLocationValidator>();
            services.AddTransient<IValidator<AcademicOutcomeTypeDto>, AcademicOutcomeTypeValidator>();
            services.AddTransient<IValidator<AcademicPGSupervisionStatusDto>, AcademicPGSupervisionStatusValidator>();
            services.AddTransient<IValidator<AcademicProfDevCommunityServiceStatusDto>, AcademicProfDevCommunityServiceStatusValidator>();
            services.AddTransient<IValidator<AcademicProfDevCommunityServiceTypeDto>, AcademicProfDevCommunityServiceTypeValidator>();
            services.AddTransient<IValidator<AcademicProjectTypeDto>, AcademicProjectTypeValidator>();
            services.AddTransient<IValidator<AcademicPublicationStatusDto>, AcademicPublicationStatusValidator>();
            services.AddTransient<IValidator<AcademicPublicationTypeDto>, AcademicPublicationTypeValidator>();
            services.AddTransient<IValidator<AcademicRecurrenceTypeDto>, AcademicRecurrenceTypeValidator>();
            services.AddTransient<IValidator<AcademicResearchProfileTypeDto>, AcademicResearchProfileTypeValidator>();
            services.AddTransient<IValidator<AcademicScientificActivityTypeDto>, AcademicScientificActivityTypeValidator>();
            services.AddTransient<IValidator<AcademicSemesterDto>, AcademicSemesterValidator>();
            services.AddTransient<IValidator<AcademicSponserRoleDto>, AcademicSponserRoleValidator>();
            services.AddTransient<IValidator<AcademicSubmissionStatusDto>, AcademicSubmissionStatusValidator>();
            services.AddTransient<IValidator<AcademicThesisTypeDto>, AcademicThesisTypeValidator>();
            services.AddTransient<IValidator<AcademicRelevanceTypeDto>, AcademicRelevanceTypeValidator>();
            services.AddTransient<IValidator<AcademicScopusCategoryDto>, AcademicScopusCategoryValidator>();
            services.AddTransient<IValidator<AcademicExpansionItemDto>, AcademicExpansionItemValidator>();
            services.AddTransient<IValidator<AcademicActivityTypeDto>, AcademicActivityTypeValidator>();
            services.AddTransient<IValidator<AcademicProgramTitleTypeDto>, AcademicProgramTitleTypeValidator>();
            services.AddTransient<IValidator<AcademicSchoolTitleTypeDto>, AcademicSchoolTitleTypeValidator>();
            services.AddTransient<IValidator<AcademicAuthorOrderDto>, AcademicAuthorOrderValidator>();
            services.AddTransient<IValidator<KeepingTypeDto>, KeepingTypeDTOValidator>();
            services.AddTransient<IValidator<TestTypeDto>, TestTypeDtoValidator>();
            services.AddTransient<IValidator<WfRequestTypeDto>, WfRequestTypeValidator>();
            services.AddTransient<IValidator<WfMasterRequestDto>, WfMasterRequestValidator>();
            services.AddTransient<IValidator<ChangeSectionDepartRequestDto>, ChangeSectionDepartRequestValidator>();
            services.AddTransient<IValidator<NewSectionDepartRequestDto>, NewSectionDepartRequestValidator>();
            services.AddTransient<IValidator<ScholarshipTypeDto>, ScholarshipTypeValidator>();
            services.AddTransient<IValidator<BackToWorkRequestDto>, BackToWorkRequestValidator>();
            services.AddTransient<IValidator<IntroductionletterRequestDto>, IntroductionletterRequestValidator>();
            services.AddTransient<IValidator<MedicalInquiryRequestDto>, MedicalInquiryRequestValidator>();
            services.AddTransient<IValidator<MedicalInsuranceRequestDto>, MedicalInsuranceRequestValidator>();
            services.AddTransient<IValidator<PrintBusinessCardRequestDto>, PrintBusinessCardRequestValidator>();
            services.AddTransient<IValidator<AssignmentRequestDto>, AssignmentRequestValidator>();
            services.AddTransient<IValidator<RenewContractRequestDto>, RenewContractRequestValidator>();
            services.AddTransient<IValidator<HousingEmployeeRequestDto>, HousingEmployeeRequestValidator>();
            services.AddTransient<IValidator<WfClientMasterRequestDto>, WfClientMasterRequestValidator>();
            services.AddTransient<IValidator<ClientTransferRequestDto>, ClientTransferRequestValidator>();
            services.AddTransient<IValidator<SocialCareTypeDto>, SocialCareTypeDtoValidator>();
            services.AddTransient<IValidator<GeneralRequestTypeCategoryDto>, GeneralRequestTypeCategoryDtoValidator>();
            services.AddTransient<IValidator<SocialCareRequestDto>, SocialCareRequestValidator>();
            services.AddTransient<IValidator<CustomerDto>, CustomerValidator>();

            // Validators for bonus types and casual requests, registered with the same transient
            // lifetime as the rest of the list.
            services.AddTransient<IValidator<BonusTypeDto>, BonusTypeValidator>();
            services.AddTransient<IValidator<CasualRequestDto>, CasualRequestValidator>();
            services.AddTransient<IValidator<CasualRequestSectionDto>, CasualRequestSectionValidator>();
  
            services.AddTransient<IValidator<HireCandidateRequestDto>, HireCandidateRequestValidator>();
            services.AddTransient<IValidator<ResignationRequestDto>, ResignationRequestValidator>();
            services.AddTransient<IValidator<WfCostCenterDto>, WfCostCenterValidator>();
            services.AddTransient<IValidator<FingerPrintTypeDto>, FingerPrintTypeValidator>();
            services.AddTransient<IValidator<PositionTasksDto>, PositionTasksValidator>();
            services.AddTransient<IValidator<FollowRequestDto>, FollowRequestValidator>();
            services.AddTransient<IValidator<WifiNetworkDto>, WifiNetworkValidator>();
            services.AddTransient<IValidator<MissionRequestDto>, MissionRequestValidator>();
            // Validators for the request save DTOs follow. Each guards the payload of a save
            // action for the matching request type.
            services.AddTransient<IValidator<WfBonusesRequestSaveDto>, WfBonusesRequestSaveValidator>();
            services.AddTransient<IValidator<WfGeneralRequestSaveDto>, WfGeneralRequestSaveValidator>();
            services.AddTransient<IValidator<WfVehiclesRequestSaveDto>, WfVehiclesRequestSaveValidator>();
            services.AddTransient<IValidator<WfResidenceRequestSaveDto>, WfResidenceRequestSaveValidator>();
            services.AddTransient<IValidator<WfNewJobRequestSaveDto>, WfNewJobRequestSaveValidator>();
            services.AddTransient<IValidator<WfFinancialPaymentRequestSaveDto>, WfFinancialPaymentSaveValidator>();
            services.AddTransient<IValidator<WfSocialCareRequestSaveDto>, WfSocialCareRequestSaveValidator>();
            services.AddTransient<IValidator<WfRenewContractRequestSaveDto>, WfRenewContractRequestSaveValidator>();
            services.AddTransient<IValidator<WfPrintBusinessCardRequestSaveDto>, WfPrintBusinessCardRequestSaveValidator>();
            services.AddTransient<IValidator<WfFinancialPaymentHrRequestSaveDto>, WfFinancialPaymentHrRequestSaveValidator>();
            services.AddTransient<IValidator<WfNewSectionDepartRequestSaveDto>, WfNewSectionDepartRequestSaveValidator>();
            services.AddTransient<IValidator<WfPurchasesRequestSaveDto>, WfPurchasesRequestSaveValidator>();
            services.AddTransient<IValidator<WfReimbursementRequestSaveDto>, WfReimbursementRequestSaveValidator>();
            services.AddTransient<IValidator<WfMedicalInquiryContractRequestSaveDto>, WfMedicalInquiryContractRequestSaveValidator>();
            services.AddTransient<IValidator<WfMonthlyEffectsRequestSaveDto>, WfMonthlyEffectsRequestSaveValidator>();
            services.AddTransient<IValidator<WfIntroductionletterRequestSaveDto>, WfIntroductionletterRequestSaveValidator>();
            services.AddTransient<IValidator<WfManpowerBudgetRequestSaveDto>, WfManpowerBudgetRequestSaveValidator>();
            services.AddTransient<IValidator<WfHousingEmployeeRequestSaveDto>, WfHousingEmployeeRequestSaveValidator>();
            services.AddTransient<IValidator<WfTransferRequestSaveDto>, WfTransferRequestSaveValidator>();
            services.AddTransient<IValidator<WfStoreTransactionRequestSaveDto>, WfStoreTransactionRequestSaveValidator>();
            services.AddTransient<IValidator<WfConslidatedPurchasesRequestSaveDto>, WfConslidatedPurchasesRequestSaveValidator>();
            services.AddTransient<IValidator<WfChangeSectionDepartRequestSaveDto>, WfChangeSectionDepartRequestSaveValidator>();
            services.AddTransient<IValidator<WfBackToWorkRequestSaveDto>, WfBackToWorkRequestSaveValidator>();
            services.AddTransient<IValidator<WfTaskForceRequestSaveDto>, WfTaskForceRequestSaveValidator>();
            services.AddTransient<IValidator<WfAssignmentRequestSaveDto>, WfAssignmentRequestSaveValidator>();
            services.AddTransient<IValidator<WfMedicalInsuranceRequestSaveDto>, WfMedicalInsuranceRequestSaveValidator>();
            services.AddTransient<IValidator<OnboardingChecklistTypeDto>, OnboardingChecklistTypeDtoValidator>();
            services.AddTransient<IValidator<WfRehireEmployeeRequestSaveDto>, WfRehireEmployeeRequestSaveValidator>();
            services.AddTransient<IValidator<HealthCertificateTypeDto>, HealthCertificateTypeValidator>();
            services.AddTransient<IValidator<UpdateHealthCertificateRequestPropertyDto>, UpdateHealthCertificateRequestPropertyDtoValidator>();
            services.AddTransient<IValidator<CircularsDecisionTypeDto>, CircularsDecisionTypeValidator>();
            services.AddTransient<IValidator<CircularsDecisionDto>, CircularsDecisionValidator>();
            services.AddTransient<IValidator<EmployeeRuleFilterDto>, EmployeeRuleFilterValidator>();
            services.AddTransient<IValidator<EmploymentStatusTypesDto>, EmploymentStatusTypesValidator>();
            services.AddTransient<IValidator<CategoryTaskDto>, CategoryTaskDtoValidator>();
            services.AddTransient<IValidator<TaskDto>, TaskDtoValidator>();
            services.AddTransient<IValidator<CountryConfigrationDto>, CountryConfigrationValidator>();
            // FluentValidation resolves by the generic DTO type, so the validator class name does
            // not need to match the DTO name. FingerAreaLogInProjectDto is checked by
            // FingerAreaLogsValidator.
            services.AddTransient<IValidator<FingerAreaLogInProjectDto>, FingerAreaLogsValidator>();
            services.AddTransient<IValidator<FingerAreaLogTasksDto>, FingerAreaLogTasksDtoValidator>();
            services.AddTransient<IValidator<FingerAreaLogUnitsDto>, FingerAreaLogUnitsDtoValidator>();
            services.AddTransient<IValidator<BlockedPasswordsDto>, BlockedPasswordsValidator>();
        }

        /// <summary>
        /// Every pair here is scoped except the Razor template engine. Each request gets one
        /// instance of each app service, shared by all consumers in that request, including the
        /// TenantContext filled by the header middleware.
        /// </summary>
        private static void AddAppServices(IServiceCollection services)
        {

            // get dependency injection to use Razor Templating
            services.AddSingleton<IRazorTemplateEngine, RazorTemplateEngine>();

            // The typeof overload behaves the same as AddScoped<TService, TImplementation>. A
            // mismatched pair is not caught at compile time; it fails when the container tries to
            // build the service.
            services.AddScoped(typeof(IAcademicAgencyNatureAppService), typeof(AcademicAgencyNatureAppService));
            services.AddScoped(typeof(IAcademicAgencyTypeAppService), typeof(AcademicAgencyTypeAppService));
            services.AddScoped(typeof(IAcademicAwardTypeAppService), typeof(AcademicAwardTypeAppService));
            services.AddScoped(typeof(IAcademicBeneficiaryTypeAppService), typeof(AcademicBeneficiaryTypeAppService));
            services.AddScoped(typeof(IAcademicCoExtraCurricularLocationAppService), typeof(AcademicCoExtraCurricularLocationAppService));
            services.AddScoped(typeof(IAcademicCommitteeAuthorizationAppService), typeof(AcademicCommitteeAuthorizationAppService));
            services.AddScoped(typeof(IAcademicCommitteeCategoryAppService), typeof(AcademicCommitteeCategoryAppService));
            services.AddScoped(typeof(IAcademicCommitteeLevelAppService), typeof(AcademicCommitteeLevelAppService));
            services.AddScoped(typeof(IAcademicCommitteeRoleAppService), typeof(AcademicCommitteeRoleAppService));
            services.AddScoped(typeof(IAcademicCommitteeTypeAppService), typeof(AcademicCommitteeTypeAppService));
            services.AddScoped(typeof(IAcademicCourseLevelAppService), typeof(AcademicCourseLevelAppService));
            services.AddScoped(typeof(IAcademicCurricularActivityCategoryAppService), typeof(AcademicCurricularActivityCategoryAppService));
            services.AddScoped(typeof(IAcademicCurricularActivityTypeAppService), typeof(AcademicCurricularActivityTypeAppService));
            services.AddScoped(typeof(IAcademicFundStatusAppService), typeof(AcademicFundStatusAppService));
            services.AddScoped(typeof(IAcademicInstituteAppService), typeof(AcademicInstituteAppService));
            services.AddScoped(typeof(IAcademicLogisticAppService), typeof(AcademicLogisticAppService));
            services.AddScoped(typeof(IAcademicNURoleAppService), typeof(AcademicNURoleAppService));
            services.AddScoped(typeof(IAcademicOnCampusLocationAppService), typeof(AcademicOnCampusLocationAppService));
            services.AddScoped(typeof(IAcademicOutcomeTypeAppService), typeof(AcademicOutcomeTypeAppService));
            services.AddScoped(typeof(IAcademicPartnerAppService), typeof(AcademicPartnerAppService));
            services.AddScoped(typeof(IAcademicPGSupervisionStatusAppService), typeof(AcademicPGSupervisionStatusAppService));
            services.AddScoped(typeof(IAcademicProfDevCommunityServiceStatusAppService), typeof(AcademicProfDevCommunityServiceStatusAppService));
            services.AddScoped(typeof(IAcademicProfDevCommunityServiceTypeAppService), typeof(AcademicProfDevCommunityServiceTypeAppService));
            services.AddScoped(typeof(IAcademicProjectTypeAppService), typeof(AcademicProjectTypeAppService));
            services.AddScoped(typeof(IAcademicPublicationStatusAppService), typeof(AcademicPublicationStatusAppService));
            services.AddScoped(typeof(IAcademicPublicationTypeAppService), typeof(AcademicPublicationTypeAppService));
            services.AddScoped(typeof(IAcademicRecurrenceTypeAppService), typeof(AcademicRecurrenceTypeAppService));
            services.AddScoped(typeof(IAcademicResearchProfileTypeAppService), typeof(AcademicResearchProfileTypeAppService));
            services.AddScoped(typeof(IAcademicScientificActivityTypeAppService), typeof(AcademicScientificActivityTypeAppService));
            services.AddScoped(typeof(IAcademicSemesterAppService), typeof(AcademicSemesterAppService));
            services.AddScoped(typeof(IAcademicSponserRoleAppService), typeof(AcademicSponserRoleAppService));
            services.AddScoped(typeof(IAcademicSubmissionStatusAppService), typeof(AcademicSubmissionStatusAppService));
            services.AddScoped(typeof(IAcademicThesisTypeAppService), typeof(AcademicThesisTypeAppService));
            services.AddScoped(typeof(IAcademicExpansionItemAppService), typeof(AcademicExpansionItemAppService));
            services.AddScoped(typeof(IAcademicActivityTypeAppService), typeof(AcademicActivityTypeAppService));
            services.AddScoped(typeof(IAcademicRelevanceTypeAppService), typeof(AcademicRelevanceTypeAppService));
            // The master request services are scoped like the academic ones above. Controllers
            // that inject several of them in one request get one instance of each.
            services.AddScoped(typeof(IMasterRequestsAppService), typeof(MasterRequestsAppService));
            services.AddScoped(typeof(IMasterRequestsSignatureAppService), typeof(MasterRequestsSignatureAppService));
            services.AddScoped(typeof(IAcademicResearchProfileAppService), typeof(AcademicResearchProfileAppService));
            services.AddScoped(typeof(IAcademicPublicationsAppService), typeof(AcademicPublicationsAppService));
            services.AddScoped(typeof(IAcademicCommitteeAppService), typeof(AcademicCommitteeAppService));
            services.AddScoped(typeof(IAcademicScientificActivityAppService), typeof(AcademicScientificActivityAppService));
            services.AddScoped(typeof(IAcademicProfDevCommunityServiceAppService), typeof(AcademicProfDevCommunityServiceAppService));
            services.AddScoped(typeof(IAcademicAwardAppService), typeof(AcademicAwardAppService));
            services.AddScoped(typeof(IAcademicSponserAppService), typeof(AcademicSponserAppService));
            services.AddScoped(typeof(IAcademicCoExtraCurricularActivityAppService), typeof(AcademicCoExtraCurricularActivityAppService));
            services.AddScoped(typeof(IAcademicPGSupervisionAppService), typeof(AcademicPGSupervisionAppService));
            services.AddScoped(typeof(IAcademicScopusCategoryAppService), typeof(AcademicScopusCategoryAppService));
            services.AddScoped(typeof(IAcademicStructInstCapBuildExpansionAppService), typeof(AcademicStructInstCapBuildExpansionAppService));
            services.AddScoped(typeof(IAcademicProgramTitleTypeAppService), typeof(AcademicProgramTitleTypeAppService));
            services.AddScoped(typeof(IAcademicSchoolTitleTypeAppService), typeof(AcademicSchoolTitleTypeAppService));
            services.AddScoped(typeof(IAcademicAuthorOrderAppService), typeof(AcademicAuthorOrderAppService));

            // Administrative Requests
            services.AddScoped(typeof(INewSectionDepartRequestAppService), typeof(NewSectionDepartRequestAppService));
            services.AddScoped(typeof(IChangeSectionDepartRequestAppService), typeof(ChangeSectionDepartRequestAppService));
            services.AddScoped(typeof(IScholarshipTypeAppService), typeof(ScholarshipTypeAppService));
            services.AddScoped(typeof(IMedicalInsuranceRequestAppService), typeof(MedicalInsuranceRequestAppService));
            services.AddScoped(typeof(IScholarshipRequestAppService), typeof(ScholarshipRequestAppService));
            services.AddScoped(typeof(IPrintBusinessCardRequestAppService), typeof(PrintBusinessCardRequestAppService));
            services.AddScoped(typeof(IBackToWorkRequestAppService), typeof(BackToWorkRequestAppService));
            services.AddScoped(typeof(IIntroductionletterRequestAppService), typeof(IntroductionletterRequestAppService));
            services.AddScoped(typeof(IMedicalInquiryRequestAppService), typeof(MedicalInquiryRequestAppService));
            services.AddScoped(typeof(IReimbursementRequestAppService), typeof(ReimbursementRequestAppService));
            services.AddScoped(typeof(ITimeSheetRequestDetailAppService), typeof(TimeSheetRequestDetailAppService));
            services.AddScoped(typeof(ITargetRequestAppService), typeof(TargetRequestAppService));

            // Registered as its interface, so consumers must ask for IKeepingTypeService; the
            // concrete class alone is not resolvable.
            services.AddScoped(typeof(IKeepingTypeService), typeof(KeepingTypeService));
            // Recruit Requests
            services.AddScoped(typeof(IJobOfferRequestAppService), typeof(jobOfferRequestAppService));
            services.AddScoped(typeof(IAssignmentRequestAppService), typeof(AssignmentRequestAppService));
            services.AddScoped(typeof(IRenewContractRequestAppService), typeof(RenewContractRequestAppService));
            services.AddScoped(typeof(IVehicleRequestAppService), typeof(VehicleRequestAppService));
            services.AddScoped(typeof(IGeneralRequestAppService), typeof(GeneralRequestAppService));
            services.AddScoped(typeof(IMaintenanceRequestAppService), typeof(MaintenanceRequestAppService));
            services.AddScoped(typeof(IMaintenanceRequestAppService), typeof(MaintenanceRequestAppService));
            services.AddScoped(typeof(INewJobRequestAppService), typeof(NewJobRequestAppService));
            services.AddScoped(typeof(IChangeEmployeeDataRequestAppService), typeof(ChangeEmployeeDataRequestAppService));
            services.AddScoped(typeof(ITransferRequestFromDepartmentService), typeof(TransferRequestFromDepartmentService));
            services.AddScoped(typeof(IHousingEmployeeRequestAppService), typeof(HousingEmployeeRequestAppService));
            services.AddScoped(typeof(INewEmployeesRequestService), typeof(NewEmployeesRequestService));
            services.AddScoped(typeof(INewEmployeesRequestSignatureService), typeof(NewEmployeesRequestSignatureService));

            // Attendance Requests
            services.AddScoped(typeof(IChangeDayOffRequestAppService), typeof(ChangeDayOffRequestAppService));
            services.AddScoped(typeof(IEmployeeDelegationRequestAppService), typeof(EmployeeDelegationRequestAppService));
            services.AddScoped(typeof(IChangeDayOffRequestSignatureAppService), typeof(ChangeDayOffRequestSignatureAppService));

            // Client Requests
            services.AddScoped(typeof(IClientMasterRequestsAppService), typeof(ClientMasterRequestsAppService));
            services.AddScoped(typeof(IClientTransferRequestAppService), typeof(ClientTransferRequestAppService));
            services.AddScoped(typeof(IClientTaskForceRequestAppService), typeof(ClientTaskForceRequestAppService));
            services.AddScoped(typeof(IClientMasterRequestsSignatureAppService), typeof(ClientMasterRequestsSignatureAppService));

            // Financial Requests
            services.AddScoped(typeof(IFinancialPaymentRequestAppService), typeof(FinancialPaymentRequestAppService));
            services.AddScoped(typeof(IFinancialPaymentHrRequestAppService), typeof(FinancialPaymentHrRequestAppService));
            services.AddScoped(typeof(IBonusesRequestAppService), typeof(BonusesRequestAppService));
            services.AddScoped(typeof(ISocialCareTypeAppService), typeof(SocialCareTypeAppService));
            services.AddScoped(typeof(IGeneralRequestTypeCategoryAppService), typeof(GeneralRequestTypeCategoryAppService));
            services.AddScoped(typeof(IVehicleTypeAppService), typeof(VehicleTypeAppService));
            services.AddScoped(typeof(IDirectionAppService), typeof(DirectionAppService));
            services.AddScoped(typeof(IMaintenanceTypeAppService), typeof(MaintenanceTypeAppService));
            services.AddScoped(typeof(IMonthlyEffectTypeAppService), typeof(MonthlyEffectTypeAppService));
            services.AddScoped(typeof(ILetterTypeAppService), typeof(LetterTypeAppService));
            services.AddScoped(typeof(ILetterAuthorityAppService), typeof(LetterAuthorityAppService));
            services.AddScoped(typeof(IMissionPlaceAppService), typeof(MissionPlaceAppService));
            services.AddScoped(typeof(IResidenceRequestAppService), typeof(ResidenceRequestAppService));
            services.AddScoped(typeof(ISocialCareRequestAppService), typeof(SocialCareRequestAppService));
            services.AddScoped(typeof(IAirTicketRequestAppService), typeof(AirTicketRequestAppService));
            services.AddScoped(typeof(IAirTicketRequestSignaturesAppService), typeof(AirTicketRequestSignaturesAppService));
            services.AddScoped(typeof(ITaskForceRequestAppService), typeof(TaskForceRequestAppService));
            services.AddScoped(typeof(IPositionTaskAppService), typeof(PositionTasksAppService));
            services.AddScoped(typeof(ICasualRequestAppService), typeof(CasualRequestAppService));
            services.AddScoped(typeof(ICasualRequestSignatureAppService), typeof(CasualRequestSignatureAppService));
            services.AddScoped(typeof(IMonthlyEffectsRequestAppService), typeof(MonthlyEffectsRequestAppService));
            services.AddScoped(typeof(IStoreTransactionRequestAppService), typeof(StoreTransactionRequestAppService));
            services.AddScoped(typeof(IHireCandidateRequestAppService), typeof(HireCandidateRequestAppService));
            services.AddScoped(typeof(IPromotionRequestAppService), typeof(PromotionRequestAppService));
            services.AddScoped(typeof(IPromotionRequestSignaturAppService), typeof(PromotionRequestSignaturAppService));
            services.AddScoped(typeof(IPenaltyRequestAppService), typeof(PenaltyRequestAppService));
            services.AddScoped(typeof(IPenaltyRequestSignaturesAppService), typeof(PenaltyRequestSignaturesAppService));
            services.AddScoped(typeof(IFingerPrintRequestAppService), typeof(FingerPrintRequestAppService));
            services.AddScoped(typeof(IFingerPrintRequestSignaturesAppService), typeof(FingerPrintRequestSignaturesAppService));
            services.AddScoped(typeof(ICompensationDayOfRequestAppService), typeof(CompensationDayOfRequestAppService));
            services.AddScoped(typeof(ICompensationDayOfRequestSignatureAppService), typeof(CompensationDayOfRequestSignatureAppService));
            services.AddScoped(typeof(ICompensationDayOfRequestFinalSignatureAppService), typeof(CompensationDayOfRequestFinalSignatureAppService));
            services.AddScoped(typeof(ILoanRequestAppService), typeof(LoanRequestAppService));
            services.AddScoped(typeof(ILoanRequestSignaturesAppService), typeof(LoanRequestSignaturesAppService));
            services.AddScoped(typeof(IPermissionsTypeConfigAppService), typeof(PermissionsTypeConfigAppService));
            services.AddScoped(typeof(INewHireRequestAppService), typeof(NewHireRequestAppService));
            services.AddScoped(typeof(INewHireRequestSignatureAppService), typeof(NewHireRequestSignatureAppService));
            services.AddScoped(typeof(IOverTimeSymphonyRequestAppService), typeof(OverTimeSymphonyRequestAppService));
            services.AddScoped(typeof(IOverTimeSymphonyRequestSignaturesAppService), typeof(OverTimeSymphonyRequestSignaturesAppService));
            services.AddScoped(typeof(ICombinedVacationRequestAppService), typeof(CombinedVacationRequestAppService));
            services.AddScoped(typeof(ICombinedVacationsRequestSignatureAppService), typeof(CombinedVacationsRequestSignatureAppService));
            services.AddScoped(typeof(IFingerAreaEmployeeAppService), typeof(FingerAreaEmployeeAppService));
            services.AddScoped(typeof(IClientVacationsRequestSignatureAppService), typeof(ClientVacationsRequestSignatureAppService));
            services.AddScoped(typeof(IFollowRequestAppService), typeof(FollowRequestAppService));
            services.AddScoped(typeof(IClientPromotionsRequestSignatureAppService), typeof(ClientPromotionsRequestSignatureAppService));
            services.AddScoped(typeof(IBranchMasterRequestsSignatureAppService), typeof(BranchMasterRequestsSignatureAppService));
            services.AddScoped(typeof(IMissionRequestAppService), typeof(MissionRequestAppService));
            services.AddScoped(typeof(IChangeRequestsSignaturesAppService), typeof(ChangeRequestsSignaturesAppService));
            services.AddScoped(typeof(IVacationPlanAppService), typeof(VacationPlanAppService));
            services.AddScoped(typeof(ITrainingCourseRequestAppService), typeof(TrainingCourseRequestAppService));
            services.AddScoped(typeof(IHelpdeskRequestAppService), typeof(HelpdeskRequestAppService));
            services.AddScoped(typeof(IHealthCertificateRequestAppService), typeof(HealthCertificateRequestAppService));
            // Tracking and lookup services continue in the same scoped pattern. Each interface is
            // resolved by controllers and other app services through constructor injection.
            services.AddScoped(typeof(IRequestTrackerAppService), typeof(RequestTrackerAppService));
            services.AddScoped(typeof(IBonusTypeAppService), typeof(BonusTypeAppService));
            services.AddScoped(typeof(IResidenceTypeAppService), typeof(ResidenceTypeAppService));
            services.AddScoped(typeof(IFinancialPaymentTypeAppService), typeof(FinancialPaymentTypeAppService));
            services.AddScoped(typeof(ITypeResidencyFeeAppService), typeof(TypeResidencyFeeAppService));
            services.AddScoped(typeof(ICompensationAllowanceTypeAppService), typeof(CompensationAllowanceTypeAppService));
            services.AddScoped(typeof(IOverTimeEventTypeAppService), typeof(OverTimeEventTypeAppService));
            services.AddScoped(typeof(ILoanRequestAppService), typeof(LoanRequestAppService));
            services.AddScoped(typeof(ILoanRequestSignaturesAppService), typeof(LoanRequestSignaturesAppService));
            services.AddScoped(typeof(IGeneralRequestTypeAppService), typeof(GeneralRequestTypeAppService));
            services.AddScoped(typeof(IOverTimeTypeAppService), typeof(OverTimeTypeAppService));
            services.AddScoped(typeof(IWfTrackAppService), typeof(WfTrackAppService));
            services.AddScoped(typeof(IWfEmployeeTrackAppService), typeof(WfEmployeeTrackAppService));
            services.AddScoped(typeof(IWfOtherEmployeeTrackAppService), typeof(WfOtherEmployeeTrackAppService));
            services.AddScoped(typeof(IDocumentsTypesAppService), typeof(DocumentsTypesAppService));
            services.AddScoped(typeof(IContractConfigurationAppService), typeof(ContractConfigurationAppService));
            services.AddScoped(typeof(IUserRequestTrackAppService), typeof(UserRequestTrackAppService));
            services.AddScoped(typeof(IReplacementEmployeeAppService), typeof(ReplacementEmployeeAppService));
            services.AddScoped(typeof(IVacationTypeAppService), typeof(VacationTypeAppService));
            services.AddScoped(typeof(IResignationReasonAppService), typeof(ResignationReasonAppService));
            services.AddScoped(typeof(IWifiNetworkAppService), typeof(WifiNetworkAppService));
            services.AddScoped(typeof(IOnboardingChecklistTypeAppService), typeof(OnboardingChecklistTypeAppService));
            services.AddScoped(typeof(INewHireOnboardingChecklistService), typeof(NewHireOnboardingChecklistService));
            services.AddScoped(typeof(IEmploymentStatusTypesAppService), typeof(EmploymentStatusTypesAppService));
            services.AddScoped(typeof(IHealthCertificateTypeAppService), typeof(HealthCertificateTypeAppService));
            services.AddScoped(typeof(IPurchasesRequestAppService), typeof(PurchasesRequestAppService));
            services.AddScoped(typeof(IConslidatedPurchasesRequestAppService), typeof(ConslidatedPurchasesRequestAppService));
            services.AddScoped(typeof(ICircularsDecisionTypeAppService), typeof(CircularsDecisionTypeAppService));
            services.AddScoped(typeof(ICircularsDecisionAppService), typeof(CircularsDecisionAppService));
            services.AddScoped(typeof(IFingerPrintInOutProjectAppService), typeof(FingerPrintInOutProjectAppService));
            services.AddScoped(typeof(IFingerAreaProjectAppService), typeof(FingerAreaProjectAppService));
            services.AddScoped(typeof(IEmployeeRuleFilterAppService), typeof(EmployeeRuleFilterAppService));
            services.AddScoped(typeof(IReplacementOrganizationStructureAppService), typeof(ReplacementOrganizationStructureAppService));
            services.AddScoped(typeof(IBlockedPasswordsAppService), typeof(BlockedPasswordsAppService));



            // WfCommonAppService and FingerAreaAppService are scoped like the others, so they
            // share the request's TenantContext with the services that depend on them.
            services.AddScoped(typeof(IWfCommonAppService), typeof(WfCommonAppService));
            services.AddScoped(typeof(IFingerAreaAppService), typeof(FingerAreaAppService));

            // Administrative Requests
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IResignationRequestAppService), typeof(ResignationRequestAppService));

            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IResignationRequestSignaturesAppService), typeof(ResignationRequestSignaturesAppService));

            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IDisclaimerRequestAppService), typeof(DisclaimerRequestAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IDisclaimerSignaturesAppService), typeof(DisclaimerSignaturesAppService));

            services.AddScoped(typeof(BLL.Workflow._IAppServices.AttendanceRequests.IFingerprintsOutsideProjectAppService), typeof(FingerprintsOutsideProjectAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AttendanceRequests.IPermissionRequestAppService), typeof(PermissionRequestAppService));
            // This is the registration the hourly Hangfire job in Configure resolves when it calls
            // SendEmailToEmployeeAfterHrApproved.
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AttendanceRequests.IPermissionRequestSignaturesAppService), typeof(PermissionRequestSignaturesAppService));

            // The overtime request, signature and final-signature services are separate
            // registrations, so each can be injected on its own.
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IOverTimeRequestAppService), typeof(OverTimeRequestAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IOverTimeRequestSignaturesAppService), typeof(OverTimeRequestSignaturesAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.AdministrativeRequests.IOverTimeRequestFinalSignaturesAppService), typeof(OverTimeRequestFinalSignaturesAppService));

            services.AddScoped(typeof(BLL.Workflow._IAppServices.BasicData.ICostCentersAppService), typeof(CostCentersAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.BasicData.IFingerPrintTypeAppService), typeof(FingerPrintTypeAppService));

            // Financial requests
            services.AddScoped(typeof(BLL.Workflow._IAppServices.BasicData.ILoanTypeAppService), typeof(LoanTypeAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.BasicData.IPenaltyTypeAppService), typeof(PenaltyTypeAppService));

            // Registered by its short interface name, while the closing-exception service below
            // uses the namespace-qualified form.
            services.AddScoped(typeof(IRequestTypeAppService), typeof(RequestTypeAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.BasicData.IRequestTypeClosingExceptionAppService), typeof(RequestTypeClosingExceptionAppService));

            services.AddScoped(typeof(IBasisConfigurationAppService), typeof(BasisConfigurationAppService));
            services.AddScoped(typeof(BLL.Workflow._IAppServices.RecruitRequests.IManpowerBudgetRequestAppService), typeof(ManpowerBudgetRequestAppService));
            services.AddScoped(typeof(IChangeInOutAttendanceAppService), typeof(ChangeInOutAttendanceAppService));
            services.AddScoped(typeof(IMobileAppVersionAppService), typeof(MobileAppVersionAppService));
            services.AddScoped(typeof(IUserTypeAppService), typeof(UserTypeAppService));
            services.AddScoped(typeof(IUsersTrackNotificationAppService), typeof(UsersTrackNotificationAppService));

            services.AddScoped(typeof(IFingerAreaRegionAppService), typeof(FingerAreaRegionAppService));
            services.AddScoped(typeof(IFingerAreaUnitAppService), typeof(FingerAreaUnitAppService));
            services.AddScoped(typeof(ISyncLogExceptionAppService), typeof(SyncLogExceptionAppService));

            // Consumers asking for ISSTServicesCallAppService receive a
            // DALTATOServicesCallAppService instance, scoped to the request.
            services.AddScoped(typeof(ISSTServicesCallAppService), typeof(DALTATOServicesCallAppService));
            services.AddScoped(typeof(IRehireEmployeeRequestAppService), typeof(RehireEmployeeRequestAppService));
            services.AddScoped(typeof(ICategoryTaskAppService), typeof(CategoryTaskAppService));
            services.AddScoped(typeof(ITaskAppService), typeof(TaskAppService));


            // Country services are scoped. Only CountryConfigrationDto has a validator registered
            // in AddValidator, so client-country payloads get no FluentValidation check.
            services.AddScoped(typeof(IClientCountryAppService), typeof(ClientCountryAppService));
            services.AddScoped(typeof(ICountryConfigrationAppService), typeof(CountryConfigrationAppService));

            // This is the last registration. Adding a service after it works the same, since the
            // order of registration within this method matters only when one interface is
            // registered more than once.
            services.AddScoped(typeof(BLL.Workflow._IAppServices.BasicData.IDisclaimerConditionAppService), typeof(DisclaimerConditionAppService));

        }
    }
}
