/*
 * Runs with the host. On start it gets a scheduler, installs the container-backed job factory,
 * schedules AutoApprovalRequest under a cron trigger read from configuration, and starts the
 * scheduler. On stop it shuts the scheduler down. The factory must be set before Start, so that
 * jobs are resolved from the container.
 */
using BLL.Workflow.AppServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Quartz;
using Quartz.Spi;
using System.Threading;
using System.Threading.Tasks;

namespace API.Workflow
{
    /// <summary>
    /// Starts the scheduler with the auto-approval job on the cron schedule of the setting
    /// ConnectionData:AutoApprovalCron.
    /// </summary>
    public class QuartzHostedService : IHostedService
    {
        private readonly ISchedulerFactory _schedulerFactory;
        private readonly IJobFactory _jobFactory;
        private readonly IConfiguration _configuration;

        public QuartzHostedService(ISchedulerFactory schedulerFactory, IJobFactory jobFactory, IConfiguration configuration)
        {
            _schedulerFactory = schedulerFactory;
            _jobFactory = jobFactory;
            _configuration = configuration;
        }

        public IScheduler Scheduler { get; private set; }

        public async Task StartAsync(CancellationToken cancellationToken)
        {
            Scheduler = await _schedulerFactory.GetScheduler(cancellationToken);
            Scheduler.JobFactory = _jobFactory;

            var job = JobBuilder.Create<AutoApprovalRequest>().WithIdentity(nameof(AutoApprovalRequest)).Build();
            // When the setting is absent, the fallback Quartz cron fires at second 0 and minute 0
            // of every hour.
            var trigger = TriggerBuilder.Create()
                .WithIdentity($"{nameof(AutoApprovalRequest)}.trigger")
                .WithCronSchedule(_configuration.GetValue<string>("ConnectionData:AutoApprovalCron") ?? "0 0 * * * ?")
                .Build();

            // Passing true replaces any existing job and trigger with the same identities, so
            // scheduling again does not fail on duplicate keys.
            await Scheduler.ScheduleJob(job, new[] { trigger }, true, cancellationToken);
            await Scheduler.Start(cancellationToken);
        }

        public async Task StopAsync(CancellationToken cancellationToken)
        {
            // Null if StartAsync never ran or failed before it obtained a scheduler.
            if (Scheduler != null)
                await Scheduler.Shutdown(cancellationToken);
        }
    }
}
