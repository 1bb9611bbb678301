/*
 * Builds the app configuration from an optional appsettings.json and environment variables,
 * registers services in a dependency container, resolves three of them and hands them to the
 * WebMonMan form. Main must assign Configuration before calling ConfigureServices, because that
 * method registers the same instance as a singleton.
 */
using IService.Email;
using IService.Setting;
using IService.WebMonitor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Email;
using Service.Setting;
using Service.WebMonitor;

namespace WebsiteMonitorMan
{
    internal static class Program
    {
        /// <summary>
        /// Set once in Main and read by ConfigureServices and the main form.
        /// </summary>
        public static IConfiguration Configuration;

        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ApplicationConfiguration.Initialize();

            var serviceCollection = new ServiceCollection();

            Configuration = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .AddEnvironmentVariables()
                .Build();

            ConfigureServices(serviceCollection);

            // The provider is disposed only after Application.Run returns. Scoped services
            // resolved here come from the root provider, so each acts as one shared instance for
            // the program's lifetime.
            using var serviceProvider = serviceCollection.BuildServiceProvider();
            var backSerService = serviceProvider.GetRequiredService<IBackSerService>();
            var settingService = serviceProvider.GetRequiredService<ISettingService>();
            var webMonService = serviceProvider.GetRequiredService<IWebMonService>();

            // Blocks on the message loop until the form closes.
            Application.Run(new WebMonMan(backSerService, settingService, webMonService, Configuration));
        }

        private static void ConfigureServices(ServiceCollection services)
        {
            // NLog
            services.AddSingleton<IConfiguration>(Configuration);
            services.AddScoped<LogEventInfo>();

            services.AddScoped<IEmailSender, EmailSender>();
            services.AddScoped<IFileService, FileService>();
            services.AddScoped<IBackSerService, BackSerService>();
            services.AddScoped<IWebMonService, WebMonService>();
            services.AddScoped<ISettingService, SettingService>();
        }
    }
}
