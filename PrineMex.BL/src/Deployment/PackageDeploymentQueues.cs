using PrineMex.Domain.Deployment;
using PrineMex.Utilities.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace PrineMex.BL.Deployment
{
    /// <summary>
    /// Shared holder of deployment coordination state; it only creates the collections and their
    /// locks, and callers must do all synchronization themselves.
    /// </summary>
    public class PackageDeploymentQueues
    {
        /// <summary>
        /// ConcurrentQueue is thread-safe on its own, so it has no companion lock object.
        /// </summary>
        private readonly ConcurrentQueue<KeyValuePair<long, DeploymentPackage>> deployerWaitQueue =
            new ConcurrentQueue<KeyValuePair<long, DeploymentPackage>>();

        /// <summary>
        /// Keeps track of the packages which are scheduled to run on a specific priority level
        /// </summary>
        private readonly object packageScheduleListLock = new object();
        private readonly List<DeploymentPackage> packageScheduleList = new List<DeploymentPackage>();

        /// <summary>
        /// Keeps track of the packages which are already processed and running on a specific priority level
        /// </summary>
        private readonly object packageProcessListLock = new object();
        private readonly List<DeploymentPackage> packageProcessList = new List<DeploymentPackage>();

        /// <summary>
        /// Keeps track of the deployments which are scheduled to run on a specific priority level
        /// </summary>
        private readonly object deploymentScheduleListLock = new object();
        private readonly List<DeploymentPackage> deploymentScheduleList = new List<DeploymentPackage>();

        /// <summary>
        /// Keeps track of the deployments which will run after scan
        /// </summary>
        private readonly object deploymentAfterScanListLock = new object();
        private readonly List<DeploymentPackage> deploymentAfterScanList = new List<DeploymentPackage>();

        /// <summary>
        /// Keeps track of the deployments which has be run at the time of scheduling e.g. via 'Run Now' functionality
        /// </summary>
        private readonly object deploymentRunNowListLock = new object();
        private readonly List<DeploymentPackage> deploymentRunNowList = new List<DeploymentPackage>();

        /// <summary>
        /// A priority queue of prioritized deployment processes waiting their turn
        /// </summary>
        private readonly object deploymentProcessPriorityQueueLock = new object();

        /// <summary>
        /// Neither the heap nor the plain lists are thread-safe; every access must hold the
        /// matching lock object exposed below.
        /// </summary>
        private readonly IHeap<long, DeploymentPackage> deploymentProcessPriorityQueue = new FibonacciHeap<long, DeploymentPackage>();

        /// <summary>
        /// A queue to check if any deployment created requires Run now when scan is complete.
        /// </summary>
        private readonly ConcurrentQueue<string> afterScanDeployQueue = new ConcurrentQueue<string>();

        /// <summary>
        /// Getters return the live collections, not copies, so any change a caller makes is seen by
        /// every other user.
        /// </summary>
        public ConcurrentQueue<KeyValuePair<long, DeploymentPackage>> DeployerWaitQueue => deployerWaitQueue;

        /// <summary>
        /// Callers should lock on this object, not on the list itself, so all code agrees on the
        /// same monitor.
        /// </summary>
        public object PackageScheduleListLock => packageScheduleListLock;
        public List<DeploymentPackage> PackageScheduleList => packageScheduleList;

        public object PackageProcessListLock => packageProcessListLock;
        public List<DeploymentPackage> PackageProcessList => packageProcessList;

        public object DeploymentScheduleListLock => deploymentScheduleListLock;
        public List<DeploymentPackage> DeploymentScheduleList => deploymentScheduleList;
            
        public object DeploymentAfterScanListLock => deploymentAfterScanListLock;
        public List<DeploymentPackage> DeploymentAfterScanList => deploymentAfterScanList;

        public object DeploymentRunNowListLock => deploymentRunNowListLock;
        public List<DeploymentPackage> DeploymentRunNowList => deploymentRunNowList;

        /// <summary>
        /// Hold this lock across a peek-then-remove sequence so another thread cannot take the same
        /// entry in between.
        /// </summary>
        public object DeploymentProcessPriorityQueueLock => deploymentProcessPriorityQueueLock;
        public IHeap<long, DeploymentPackage> DeploymentProcessPriorityQueue => deploymentProcessPriorityQueue;

        /// <summary>
        /// Thread-safe like the deployer wait queue; enqueue and dequeue need no extra lock.
        /// </summary>
        public ConcurrentQueue<string> AfterScanDeployQueue => afterScanDeployQueue;
    }
}
