/*
 * Lets the scheduler build each fired job by resolving the job's type from the
 * dependency-injection container, then disposes the job when the scheduler returns it.
 */
using Microsoft.Extensions.DependencyInjection;
using Quartz;
using Quartz.Spi;
using System;

namespace API.Workflow
{
    /// <summary>
    /// Creates the scheduled jobs from the program's container.
    /// </summary>
    public class JobFactory : IJobFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public JobFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
        {
            // Throws when the job type isn't registered, so every scheduled job class must be
            // registered in the container.
            return (IJob)_serviceProvider.GetRequiredService(bundle.JobDetail.JobType);
        }

        public void ReturnJob(IJob job)
        {
            (job as IDisposable)?.Dispose();
        }
    }
}
