/*
 * Throttles deployment tasks, treating the scan configuration's DeploymentThreads value as the
 * count of running tasks. AddTask starts a task while that count is below MaxDeploymentThreads and
 * queues it otherwise. Each completed task decrements the count and starts at most one queued
 * task.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Ralvorix.Scanning;
using PrineMex.BL;

namespace PrineMex.Deployment
{
    public class TaskHandler : ITaskHandler
    {
        private readonly IScanConfig _scanConfig;
        private readonly ConcurrentQueue<Task> _waitingTasks = new ConcurrentQueue<Task>();
        private readonly object _threadChangeLock = new object();

        public TaskHandler(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }        

        public void AddTask(Task t)
        {
            lock (_threadChangeLock)
            {
                // For example, with a maximum of 2 and two tasks running, the new task waits in
                // the queue.
                if (_scanConfig.DeploymentThreads < _scanConfig.MaxDeploymentThreads)
                {
                    StartTask(t);
                }
                else
                {
                    _waitingTasks.Enqueue(t);
                }
            }
        }

        private void StartNextTaskIfRequired()
        {
            if (_waitingTasks.TryDequeue(out var t))
            {
                StartTask(t);
            }
        }

        private void StartTask(Task t)
        {
            ++_scanConfig.DeploymentThreads;
            // With no continuation options, the continuation runs whether the task succeeds,
            // faults or is cancelled, so the slot is released in each case. The task must not have
            // been started yet, because Start requires an unstarted task.
            t.ContinueWith(HandleTaskCompleted);
            t.Start();
        }

        private void HandleTaskCompleted(Task t)
        {
            lock (_threadChangeLock)
            {
                --_scanConfig.DeploymentThreads;

                // Each completion frees one slot and starts at most one waiting job, under the same
                // lock as AddTask, so no new job takes the slot in between.
                StartNextTaskIfRequired();
            }
        }
    }
}
