/*
 * Base for services: a shared static NLog logger plus the log event and configuration handed in by
 * each derived service.
 */
using Microsoft.Extensions.Configuration;
using NLog;

namespace Service
{
    public class BaseService
    {

        public static Logger _logger = LogManager.GetCurrentClassLogger();

        protected readonly IConfiguration _config;

        public LogEventInfo _logEventInfo;

        public BaseService(LogEventInfo logEventInfo, IConfiguration configuration)
        {
            _logEventInfo = logEventInfo;
            _config = configuration;
        }
    }
}
