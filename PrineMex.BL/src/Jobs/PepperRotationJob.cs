/*
 * Rotates the pepper through the pepper rotator every hour and also at startup, using a new
 * database connection and the service version read once from the scan configuration.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class PepperRotationJob : JobDefinition
    {
        private readonly IPepperRotator _pepperRotator;
        private readonly IDatabase _db;
        private readonly string _serviceVersion;

        public PepperRotationJob(IPepperRotator pepperRotator, IDatabase db, IScanConfig scanConfig)
            : base(TimeSpan.FromHours(1), nameof(PepperRotationJob))
        {
            _pepperRotator = pepperRotator ?? throw new ArgumentNullException(nameof(pepperRotator));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            TriggerOnStartup = true;
            // The null-conditional makes both a null scanConfig and a null ServiceVersion throw
            // ArgumentNullException naming scanConfig.
            _serviceVersion = scanConfig?.ServiceVersion ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The connection is disposed whether RotatePepper returns or throws; the rotator also
            // receives the database object itself.
            using (var connection = _db.NewDbConnection(25, "Service", "PepperRotationJob"))
            {
                _pepperRotator.RotatePepper(connection, _db, _serviceVersion);
            }
        }
    }
}
